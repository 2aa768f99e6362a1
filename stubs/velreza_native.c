/*
 * Stand-in for SolveVia.Branevio.Velreza.Native, the board's native driver, which these machines
 * lack along with the USB board behind it. It is not the driver: it simulates eight boards in
 * memory so that the library's own code runs for real. gcc builds it into
 * SolveVia.Branevio.Velreza.Native.so beside the programs that load it (stubs/Stub.targets).
 *
 * Each board has 2 modules of each kind, module m wired to module m of the opposite kind: a sync
 * copies digital output m into digital input m, bit for bit, and analog output m, channel c, into
 * analog input m, channel c. The values below are those of the simulated device.
 */
#include <pthread.h>
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <time.h>

#define BOARDS 8
#define MODULES 2
#define DIGITAL_CHANNELS 16
#define ANALOG_CHANNELS 4
#define ANALOG_OUTPUT_MAXIMUM_RAW 4095 /* 12 bits over 0-10 V */
#define ANALOG_INPUT_MAXIMUM_RAW 65535 /* 16 bits over 0-10 V */
#define MINIMUM_VOLTAGE 0.0f
#define MAXIMUM_VOLTAGE 10.0f
#define INPUT_RESISTANCE 250.0f        /* ohms: an analog input's current is its voltage over this */
#define FIRMWARE_VERSION { 1, 2 }
#define HARDWARE_VERSION { 2, 0 }
#define I2C_FREQUENCY 400              /* kHz, the default of each of the three buses */
#define USB_TRANSACTION_SIZE 64        /* bytes, out and in */
#define USB_INTERVAL 1                 /* ms */
#define USB_TRANSACTION_TIME 125       /* us, out and in */

#define INVALID_OPERATION "System.InvalidOperationException"
#define OUT_OF_RANGE "System.ArgumentOutOfRangeException"

enum { DIGITAL_OUTPUT, DIGITAL_INPUT, ANALOG_OUTPUT, ANALOG_INPUT, KINDS };
enum { SUCCESS = 0, NOT_ACKNOWLEDGED = 1 };

static const char *kind_names[KINDS] = { "digital_output", "digital_input", "analog_output", "analog_input" };
static const uint8_t channel_counts[KINDS] = { DIGITAL_CHANNELS, DIGITAL_CHANNELS, ANALOG_CHANNELS, ANALOG_CHANNELS };

typedef void (*handler)(void);
typedef struct { uint8_t major, minor; } version;

struct board;
struct module;

typedef struct channel {
    struct module *module;
    uint8_t address;
    uint16_t raw;                      /* analog output: as set; analog input: as converted */
    uint16_t sent;                     /* analog output: the raw value last written to the bus */
    uint8_t conversions;
    int32_t data_rate;
    handler state_changed, conversion_completed, raw_value_changed;
} channel;

typedef struct module {
    struct board *board;
    int kind;
    uint8_t address;
    int32_t answering, i2c_result;
    uint16_t state;                    /* digital: bit c is channel c */
    uint16_t sent;                     /* digital output: the state last written to the bus */
    handler i2c_failed, state_changed;
    channel channels[DIGITAL_CHANNELS];
} module;

typedef struct background_sync {
    struct board *board;
    pthread_t thread;
    int32_t running, stopping, joinable, priority;
    handler synced, exception_thrown;
} background_sync;

typedef struct board {
    uint8_t address;
    int32_t open;
    uint16_t i2c_frequency[3], i2c_iteration_time;
    uint64_t i2c_iterations;
    int8_t usb_frames_to_sync;
    uint8_t i2c_output_settling_time;
    module modules[KINDS][MODULES];
    background_sync background_sync;
} board;

static board boards[BOARDS];
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

__attribute__((constructor)) static void init(void)
{
    for (int b = 0; b < BOARDS; b++) {
        board *v = &boards[b];
        v->address = b;
        v->i2c_frequency[0] = v->i2c_frequency[1] = v->i2c_frequency[2] = I2C_FREQUENCY;
        v->usb_frames_to_sync = 1;
        v->background_sync.board = v;
        v->background_sync.priority = 2; /* ThreadPriority.Normal */
        for (int k = 0; k < KINDS; k++)
            for (int m = 0; m < MODULES; m++) {
                module *mod = &v->modules[k][m];
                mod->board = v;
                mod->kind = k;
                mod->address = m;
                mod->answering = 1;
                for (int c = 0; c < channel_counts[k]; c++) {
                    mod->channels[c].module = mod;
                    mod->channels[c].address = c;
                    mod->channels[c].conversions = 1;
                }
            }
    }
}

/* The error state is per thread: the background loop's failure is its own. */
static __thread int32_t error;
static __thread char error_type[64], error_message[256];

static void clear(void) { error = 0; }

static void fail(const char *type, const char *format, ...)
{
    va_list args;
    va_start(args, format);
    vsnprintf(error_message, sizeof error_message, format, args);
    va_end(args);
    snprintf(error_type, sizeof error_type, "%s", type);
    error = 1;
}

int32_t velreza_error(void) { return error; }
const uint8_t *velreza_get_error_type(void) { return (const uint8_t *)error_type; }
const uint8_t *velreza_get_error_message(void) { return (const uint8_t *)error_message; }

/* ---- Boards ---- */

board *velreza_at_address(uint8_t address)
{
    clear();
    if (address < BOARDS)
        return &boards[address];
    fail(OUT_OF_RANGE, "There is no board at address %u; boards are at 0-%d", address, BOARDS - 1);
    return NULL;
}

void velreza_open(board *b) { clear(); b->open = 1; }
int32_t velreza_get_is_open(board *b) { clear(); return b->open; }

void velreza_close(board *b)
{
    clear();
    if (!b->open)
        fail(INVALID_OPERATION, "Board %u is not open", b->address);
    b->open = 0;
}

static int32_t number_of_modules(void) { clear(); return MODULES; }
int32_t velreza_get_number_of_digital_output_modules(board *b) { return number_of_modules(); }
int32_t velreza_get_number_of_digital_input_modules(board *b) { return number_of_modules(); }
int32_t velreza_get_number_of_analog_output_modules(board *b) { return number_of_modules(); }
int32_t velreza_get_number_of_analog_input_modules(board *b) { return number_of_modules(); }

static module *get_module(board *b, int kind, uint8_t address)
{
    clear();
    if (address < MODULES)
        return &b->modules[kind][address];
    fail(OUT_OF_RANGE, "Board %u has no %s module %u", b->address, kind_names[kind], address);
    return NULL;
}

module *velreza_get_digital_output_module(board *b, uint8_t a) { return get_module(b, DIGITAL_OUTPUT, a); }
module *velreza_get_digital_input_module(board *b, uint8_t a) { return get_module(b, DIGITAL_INPUT, a); }
module *velreza_get_analog_output_module(board *b, uint8_t a) { return get_module(b, ANALOG_OUTPUT, a); }
module *velreza_get_analog_input_module(board *b, uint8_t a) { return get_module(b, ANALOG_INPUT, a); }

static uint64_t microseconds(void)
{
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    return (uint64_t)t.tv_sec * 1000000 + t.tv_nsec / 1000;
}

static void call(handler h) { if (h) h(); }

#define CALLS (KINDS * MODULES + MODULES * (DIGITAL_CHANNELS + 1) + MODULES * ANALOG_CHANNELS * 2)

/* One sync of a board, under the lock; the handlers it owes are collected, then called unlocked. */
static int sync_board(board *b)
{
    handler calls[CALLS];
    int n = 0;

    pthread_mutex_lock(&lock);
    if (!b->open) {
        pthread_mutex_unlock(&lock);
        fail(INVALID_OPERATION, "Board %u is not open", b->address);
        return 0;
    }
    uint64_t start = microseconds();
    for (int m = 0; m < MODULES; m++) {
        module *dout = &b->modules[DIGITAL_OUTPUT][m], *din = &b->modules[DIGITAL_INPUT][m];
        module *aout = &b->modules[ANALOG_OUTPUT][m], *ain = &b->modules[ANALOG_INPUT][m];

        for (int k = 0; k < KINDS; k++) {
            module *mod = &b->modules[k][m];
            if (!mod->answering && mod->i2c_result == SUCCESS) {
                mod->i2c_result = NOT_ACKNOWLEDGED;
                calls[n++] = mod->i2c_failed;
            }
        }

        if (dout->answering)
            dout->sent = dout->state;
        if (aout->answering)
            for (int c = 0; c < ANALOG_CHANNELS; c++)
                aout->channels[c].sent = aout->channels[c].raw;

        if (din->answering) {
            uint16_t changed = din->state ^ dout->sent;
            din->state = dout->sent;
            for (int c = 0; c < DIGITAL_CHANNELS; c++)
                if (changed & (1u << c))
                    calls[n++] = din->channels[c].state_changed;
            if (changed)
                calls[n++] = din->state_changed;
        }

        if (ain->answering)
            for (int c = 0; c < ANALOG_CHANNELS; c++) {
                channel *ch = &ain->channels[c];
                if (ch->conversions == 0)
                    continue;
                float volts = aout->channels[c].sent * MAXIMUM_VOLTAGE / ANALOG_OUTPUT_MAXIMUM_RAW;
                uint32_t sum = 0;
                for (int i = 0; i < ch->conversions; i++)
                    sum += (uint16_t)(volts / MAXIMUM_VOLTAGE * ANALOG_INPUT_MAXIMUM_RAW + 0.5f);
                uint16_t raw = sum / ch->conversions;
                int changed = raw != ch->raw;
                ch->raw = raw;
                calls[n++] = ch->conversion_completed;
                if (changed)
                    calls[n++] = ch->raw_value_changed;
            }
    }
    b->i2c_iteration_time = (uint16_t)(microseconds() - start);
    b->i2c_iterations++;
    pthread_mutex_unlock(&lock);

    for (int i = 0; i < n; i++)
        call(calls[i]);
    return 1;
}

void velreza_sync(board *b) { clear(); sync_board(b); }

/* ---- Board information and settings ---- */

uint16_t velreza_get_i2c_iteration_time(board *b) { clear(); return b->i2c_iteration_time; }
uint64_t velreza_get_number_of_i2c_iterations(board *b) { clear(); return b->i2c_iterations; }
version velreza_get_firmware_version(board *b) { clear(); return (version)FIRMWARE_VERSION; }
version velreza_get_hardware_version(board *b) { clear(); return (version)HARDWARE_VERSION; }
uint16_t velreza_get_usb_out_transaction_size(board *b) { clear(); return USB_TRANSACTION_SIZE; }
uint16_t velreza_get_usb_in_transaction_size(board *b) { clear(); return USB_TRANSACTION_SIZE; }
uint16_t velreza_get_usb_interval(board *b) { clear(); return USB_INTERVAL; }
uint16_t velreza_get_usb_out_transaction_time(board *b) { clear(); return USB_TRANSACTION_TIME; }
uint16_t velreza_get_usb_in_transaction_time(board *b) { clear(); return USB_TRANSACTION_TIME; }
int8_t velreza_get_number_of_usb_frames_to_sync(board *b) { clear(); return b->usb_frames_to_sync; }
void velreza_set_number_of_usb_frames_to_sync(board *b, int8_t v) { clear(); b->usb_frames_to_sync = v; }
uint8_t velreza_get_i2c_output_settling_time(board *b) { clear(); return b->i2c_output_settling_time; }
void velreza_set_i2c_output_settling_time(board *b, uint8_t v) { clear(); b->i2c_output_settling_time = v; }

static void set_i2c_frequency(board *b, int bus, uint16_t khz)
{
    clear();
    if (khz == 0)
        fail(OUT_OF_RANGE, "I2C bus %d of board %u cannot run at 0 kHz", bus + 1, b->address);
    else
        b->i2c_frequency[bus] = khz;
}

uint16_t velreza_get_i2c1_frequency(board *b) { clear(); return b->i2c_frequency[0]; }
uint16_t velreza_get_i2c2_frequency(board *b) { clear(); return b->i2c_frequency[1]; }
uint16_t velreza_get_i2c3_frequency(board *b) { clear(); return b->i2c_frequency[2]; }
void velreza_set_i2c1_frequency(board *b, uint16_t v) { set_i2c_frequency(b, 0, v); }
void velreza_set_i2c2_frequency(board *b, uint16_t v) { set_i2c_frequency(b, 1, v); }
void velreza_set_i2c3_frequency(board *b, uint16_t v) { set_i2c_frequency(b, 2, v); }

/* ---- Background sync ---- */

background_sync *velreza_get_background_sync(board *b) { clear(); return &b->background_sync; }

static void *loop(void *argument)
{
    background_sync *s = argument;
    while (!s->stopping) {
        if (!sync_board(s->board)) {
            s->running = 0;
            call(s->exception_thrown);
            return NULL;
        }
        call(s->synced);
        int ms = s->board->usb_frames_to_sync > 1 ? s->board->usb_frames_to_sync : 1;
        nanosleep(&(struct timespec){ 0, ms * 1000000L }, NULL);
    }
    s->running = 0;
    return NULL;
}

void background_sync_start(background_sync *s)
{
    clear();
    if (!s->board->open) {
        fail(INVALID_OPERATION, "Board %u is not open", s->board->address);
        return;
    }
    if (s->running)
        return;
    if (s->joinable)
        pthread_join(s->thread, NULL);
    s->stopping = 0;
    s->running = s->joinable = 1;
    pthread_create(&s->thread, NULL, loop, s);
}

void background_sync_stop(background_sync *s)
{
    clear();
    s->stopping = 1;
    if (s->joinable && !pthread_equal(s->thread, pthread_self())) {
        pthread_join(s->thread, NULL);
        s->joinable = 0;
    }
}

int32_t background_sync_is_running(background_sync *s) { clear(); return s->running; }
int32_t background_sync_get_priority(background_sync *s) { clear(); return s->priority; }

void background_sync_set_priority(background_sync *s, int32_t priority)
{
    clear();
    if (priority < 0 || priority > 4)
        fail(OUT_OF_RANGE, "Priority %d of board %u's background sync is not 0-4", priority, s->board->address);
    else
        s->priority = priority;
}

void background_sync_subscribe_synced(background_sync *s, handler h) { clear(); s->synced = h; }
void background_sync_subscribe_exception_thrown(background_sync *s, handler h) { clear(); s->exception_thrown = h; }

/* ---- What every module and channel has ---- */

static uint8_t module_address(module *m) { clear(); return m->address; }
static int32_t i2c_result(module *m) { clear(); return m->i2c_result; }
static void subscribe_i2c_failed(module *m, handler h) { clear(); m->i2c_failed = h; }
static int32_t number_of_channels(module *m) { clear(); return channel_counts[m->kind]; }
static uint8_t channel_address(channel *c) { clear(); return c->address; }

static void acknowledge_i2c_failure(module *m)
{
    clear();
    pthread_mutex_lock(&lock);
    m->i2c_result = SUCCESS;
    pthread_mutex_unlock(&lock);
}

static channel *get_channel(module *m, uint8_t address)
{
    clear();
    if (address < channel_counts[m->kind])
        return &m->channels[address];
    fail(OUT_OF_RANGE, "Module %u (%s) of board %u has no channel %u",
         m->address, kind_names[m->kind], m->board->address, address);
    return NULL;
}

#define MODULE_EXPORTS(kind)                                                                    \
    uint8_t kind##_get_address(module *m) { return module_address(m); }                         \
    int32_t kind##_get_i2c_result(module *m) { return i2c_result(m); }                          \
    void kind##_acknowledge_i2c_failure(module *m) { acknowledge_i2c_failure(m); }              \
    void kind##_subscribe_i2c_failed(module *m, handler h) { subscribe_i2c_failed(m, h); }      \
    int32_t kind##_get_number_of_channels(module *m) { return number_of_channels(m); }          \
    channel *kind##_get_channel(module *m, uint8_t a) { return get_channel(m, a); }             \
    uint8_t kind##_channel_get_address(channel *c) { return channel_address(c); }

MODULE_EXPORTS(digital_output)
MODULE_EXPORTS(digital_input)
MODULE_EXPORTS(analog_output)
MODULE_EXPORTS(analog_input)

/* ---- Digital output ---- */

uint16_t digital_output_get_state(module *m) { clear(); return m->state; }
void digital_output_set_state(module *m, uint16_t state) { clear(); m->state = state; }
int32_t digital_output_channel_get_state(channel *c) { clear(); return (c->module->state >> c->address) & 1; }

void digital_output_channel_set_state(channel *c, int32_t state)
{
    clear();
    pthread_mutex_lock(&lock);
    if (state)
        c->module->state |= 1u << c->address;
    else
        c->module->state &= ~(1u << c->address);
    pthread_mutex_unlock(&lock);
}

/* ---- Digital input ---- */

uint16_t digital_input_get_state(module *m) { clear(); return m->state; }
void digital_input_subscribe_state_changed(module *m, handler h) { clear(); m->state_changed = h; }
int32_t digital_input_channel_get_state(channel *c) { clear(); return (c->module->state >> c->address) & 1; }
void digital_input_channel_subscribe_state_changed(channel *c, handler h) { clear(); c->state_changed = h; }

/* ---- Analog output ---- */

uint16_t analog_output_channel_get_maximum_raw_value(void) { clear(); return ANALOG_OUTPUT_MAXIMUM_RAW; }
float analog_output_channel_get_minimum_voltage(void) { clear(); return MINIMUM_VOLTAGE; }
float analog_output_channel_get_maximum_voltage(void) { clear(); return MAXIMUM_VOLTAGE; }
uint16_t analog_output_channel_get_raw_value(channel *c) { clear(); return c->raw; }

float analog_output_channel_get_voltage(channel *c)
{
    clear();
    return c->raw * MAXIMUM_VOLTAGE / ANALOG_OUTPUT_MAXIMUM_RAW;
}

void analog_output_channel_set_raw_value(channel *c, uint16_t raw)
{
    clear();
    if (raw > ANALOG_OUTPUT_MAXIMUM_RAW)
        fail(OUT_OF_RANGE, "Raw value %u of analog output %u.%u on board %u is above %d",
             raw, c->module->address, c->address, c->module->board->address, ANALOG_OUTPUT_MAXIMUM_RAW);
    else
        c->raw = raw;
}

void analog_output_channel_set_voltage(channel *c, float volts)
{
    clear();
    if (!(volts >= MINIMUM_VOLTAGE && volts <= MAXIMUM_VOLTAGE))
        fail(OUT_OF_RANGE, "Voltage %g of analog output %u.%u on board %u is outside %g-%g V",
             volts, c->module->address, c->address, c->module->board->address, MINIMUM_VOLTAGE, MAXIMUM_VOLTAGE);
    else
        c->raw = (uint16_t)(volts / MAXIMUM_VOLTAGE * ANALOG_OUTPUT_MAXIMUM_RAW + 0.5f);
}

/* ---- Analog input ---- */

uint16_t analog_input_channel_get_raw_value(channel *c) { clear(); return c->raw; }

float analog_input_channel_get_voltage(channel *c)
{
    clear();
    return c->raw * MAXIMUM_VOLTAGE / ANALOG_INPUT_MAXIMUM_RAW;
}

float analog_input_channel_get_current(channel *c) { return analog_input_channel_get_voltage(c) / INPUT_RESISTANCE; }
int32_t analog_input_channel_is_enabled(channel *c) { clear(); return c->conversions > 0; }
uint8_t analog_input_channel_get_number_of_conversions(channel *c) { clear(); return c->conversions; }
void analog_input_channel_set_number_of_conversions(channel *c, uint8_t n) { clear(); c->conversions = n; }
int32_t analog_input_channel_get_data_rate(channel *c) { clear(); return c->data_rate; }
void analog_input_channel_set_data_rate(channel *c, int32_t rate) { clear(); c->data_rate = rate; }
void analog_input_channel_subscribe_conversion_completed(channel *c, handler h) { clear(); c->conversion_completed = h; }
void analog_input_channel_subscribe_raw_value_changed(channel *c, handler h) { clear(); c->raw_value_changed = h; }

/* ---- For tests only: unplug a module, or plug it back ---- */

void stub_set_module_answering(uint8_t b, const char *kind, uint8_t m, int32_t answering)
{
    clear();
    for (int k = 0; k < KINDS; k++)
        if (b < BOARDS && m < MODULES && strcmp(kind, kind_names[k]) == 0) {
            boards[b].modules[k][m].answering = answering;
            return;
        }
    fail(OUT_OF_RANGE, "There is no %s module %u on board %u", kind, m, b);
}
